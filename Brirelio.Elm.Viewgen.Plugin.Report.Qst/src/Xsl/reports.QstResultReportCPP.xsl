<?xml version="1.0" encoding="UTF-8"?>
<!-- Tax-at-source result: the confirmed persons and salaries, and (doTableMessagesWarnings) the warnings and
     corrections awaited from the company. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:include href="common.xsl"/>
  <xsl:output method="text" encoding="UTF-8"/>
  <xsl:param name="doTableConfirmations" select="true()"/>
  <xsl:param name="doTableMessagesWarnings" select="false()"/>
  <xsl:template match="/">
    <xsl:variable name="salaries" select="//*[local-name() = 'TaxAtSourceSalary']"/>
    <xsl:if test="$salaries">
      <xsl:call-template name="header">
        <xsl:with-param name="title"><xsl:call-template name="msg"><xsl:with-param name="key" select="'title'"/></xsl:call-template></xsl:with-param>
      </xsl:call-template>
      <xsl:call-template name="qst-cantons"/>
      <xsl:if test="$doTableConfirmations">
        <xsl:value-of select="'# '"/><xsl:call-template name="msg"><xsl:with-param name="key" select="'confirmations'"/></xsl:call-template><xsl:value-of select="$nl"/>
        <xsl:call-template name="group"><xsl:with-param name="salaries" select="$salaries"/></xsl:call-template>
      </xsl:if>
      <xsl:if test="$doTableMessagesWarnings">
        <xsl:value-of select="'# '"/><xsl:call-template name="msg"><xsl:with-param name="key" select="'warnings'"/></xsl:call-template><xsl:value-of select="$nl"/>
        <xsl:for-each select="//*[local-name() = 'Person'][.//*[local-name() = 'Warning' or local-name() = 'AwaitCorrectionFromCompany']]">
          <xsl:call-template name="person"/>
          <xsl:call-template name="values"><xsl:with-param name="nodes" select=".//*[local-name() = 'Warning' or local-name() = 'AwaitCorrectionFromCompany']"/></xsl:call-template>
        </xsl:for-each>
      </xsl:if>
    </xsl:if>
  </xsl:template>
</xsl:stylesheet>
