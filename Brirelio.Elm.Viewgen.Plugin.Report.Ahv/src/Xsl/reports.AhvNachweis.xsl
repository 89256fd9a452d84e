<?xml version="1.0" encoding="UTF-8"?>
<!-- AHV proof of insurance (Versicherungsnachweis): one page per person with an AHV-AVS salary. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:param name="ahvLogo" select="''"/>
  <xsl:template match="/">
    <xsl:for-each select="//*[local-name() = 'Staff']/*[local-name() = 'Person'][.//*[local-name() = 'AHV-AVS-Salary']]">
      <xsl:if test="position() &gt; 1"><xsl:value-of select="concat('@page', $nl)"/></xsl:if>
      <xsl:if test="$ahvLogo != ''"><xsl:value-of select="concat('@image ', $ahvLogo, $nl)"/></xsl:if>
      <xsl:call-template name="header"><xsl:with-param name="title" select="concat('AHV-Versicherungsnachweis / Certificat d', &quot;'&quot;, 'assurance AVS')"/></xsl:call-template>
      <xsl:call-template name="person"/>
      <xsl:for-each select=".//*[local-name() = 'AHV-AVS-Salary']">
        <xsl:variable name="ref" select="@institutionIDRef"/>
        <xsl:value-of select="concat('AHV-AVS ', substring-after($ref, '#'), $nl)"/>
        <xsl:call-template name="values">
          <xsl:with-param name="nodes" select="//*[local-name() = 'Institutions']/*[local-name() = 'AHV-AVS'][concat('#', @institutionID) = $ref]"/>
        </xsl:call-template>
      </xsl:for-each>
    </xsl:for-each>
  </xsl:template>
</xsl:stylesheet>
