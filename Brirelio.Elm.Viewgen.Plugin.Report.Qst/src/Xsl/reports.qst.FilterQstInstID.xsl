<?xml version="1.0" encoding="UTF-8"?>
<!-- Keeps of the tax-at-source data only the institution institutionIDRef and the salaries referring to it (either
     reference with or without '#'); everything else is copied unchanged. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:param name="institutionIDRef" select="''"/>
  <xsl:param name="insuranceID" select="''"/>
  <xsl:param name="domain" select="'TaxAtSource'"/>
  <xsl:param name="denominationFilterEnabled" select="'0'"/>
  <xsl:variable name="id" select="concat(substring-after($institutionIDRef, '#'), substring($institutionIDRef, 1, number(not(starts-with($institutionIDRef, '#'))) * string-length($institutionIDRef)))"/>
  <xsl:template match="*">
    <xsl:choose>
      <xsl:when test="local-name() = $domain and local-name(..) = 'Institutions' and @institutionID != $id"/>
      <xsl:when test="local-name() = concat($domain, 'Salary') and @institutionIDRef != concat('#', $id) and @institutionIDRef != $id"/>
      <xsl:otherwise><xsl:copy><xsl:apply-templates select="@* | node()"/></xsl:copy></xsl:otherwise>
    </xsl:choose>
  </xsl:template>
  <xsl:template match="@* | text() | comment() | processing-instruction()">
    <xsl:copy/>
  </xsl:template>
</xsl:stylesheet>
