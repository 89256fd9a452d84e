<?xml version="1.0" encoding="UTF-8"?>
<!-- Tax-at-source statement: persons, tax-at-source salaries and totals per canton (institution). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:template match="/">
    <xsl:call-template name="report">
      <xsl:with-param name="institution" select="'TaxAtSource'"/>
      <xsl:with-param name="salary" select="'TaxAtSourceSalary'"/>
    </xsl:call-template>
    <xsl:if test="//*[local-name() = 'TaxAtSourceSalary']"><xsl:call-template name="qst-cantons"/></xsl:if>
  </xsl:template>
</xsl:stylesheet>
